Ending 18
end()
