Ending 15
end()
