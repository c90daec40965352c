Ending 30
end()
